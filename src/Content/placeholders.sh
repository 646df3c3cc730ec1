#!/bin/sh
# Makes the blank placeholder art and sound: flat fills in the four greys that PaletteSwap maps
# (white, 178, 117, black). Needs imagemagick and sox; run from src/Content.
set -e
C=/usr/bin/convert
W=white; L='rgb(178,178,178)'; D='rgb(117,117,117)'; B=black
mkdir -p Texture/Sprites Texture/Map Audio/SE
$C -size 160x144 xc:none -fill "$D" -draw 'rectangle 32,56 127,87' Texture/Logo.png
$C -size 160x144 xc:"$L" Texture/TitleScreen.png
$C -size 1x1 xc:"$B" Texture/Black.png
$C -size 1x1 xc:"$W" Texture/White.png
for s in Head:$B Block:$D DoorBlock:$D TriggerBlock:$L ContinuePoint:$L SpikeBlock_0:$B \
         CollectibleBlock_0:$B CollectibleBlock_1:$B CollectibleBlock_2:$B; do
    $C -size 8x8 xc:"${s#*:}" "Texture/Sprites/${s%%:*}.png"
done
$C -size 2x2 xc:"$D" Texture/Sprites/Particle.png
# Tile sheets: 8x8 tiles in a row, tile N at x = 8N.
$C -size 8x8 xc:"$B" xc:"$D" xc:"$L" xc:"$W" +append Texture/Map/Tiles.png
for n in $(seq -w 0 14); do
    sox -n -r 22050 -b 16 -c 1 "Audio/SE/$n.wav" synth 0.25 square 880 vol 0.5
done
